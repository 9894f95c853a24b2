namespace Rt_EDMS
{
	using System.Runtime.InteropServices;
	using System;
	using rt_basic;

	/// <summary>
	/// Declared as IUnknown-based, so the native side calls these members by vtable slot, not by
	/// name. Reordering, inserting or removing a member here shifts every later slot and makes
	/// calls land on the wrong native method.
	/// </summary>
	[ComVisible(true),
	Guid("3B36A1DE-F085-437F-A13F-0D02E6D01A84"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IEDMS_TaskLifeCycleRequestExt : IEDMS_TaskBaseExt
	{
		/// <summary>
		/// Each BSTR return is freed by the interop marshaler after it is copied into a managed
		/// string, so callers have no native memory to release.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHRID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetObjectGUID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDescription(); 	// Returns (BSTR)

		/// <summary>
		/// The enum is passed as its underlying integer, so the managed enum values must match the
		/// native numbering exactly.
		/// </summary>
		TTaskStateType GetTaskState(); 	// Returns (enum)

		TTaskType GetTaskType(); 	// Returns (enum)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAssigneeGUID(); 	// Returns (BSTR)

		/// <summary>
		/// Exposed as a plain int rather than an enum, so no value range is enforced on this side.
		/// </summary>
		int GetAssignmentType(); 	// Returns (long)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCompletedByGUID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskStreamList /* Rt_EDMS.IEDMS_TaskStreamList */ GetStreamList(); 	// Returns (Interface TaskStreamList)

		void SetGUID
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		void SetHRID
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		void SetObjectGUID
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		void SetDescription
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		void SetTaskState
		(
			TTaskStateType /* Rt_EDMS.TTaskStateType */ argValue
		); 	// Parameters as (enum)

		void SetTaskType
		(
			TTaskType /* Rt_EDMS.TTaskType */ argValue
		); 	// Parameters as (enum)

		void SetAssigneeGUID
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		void SetAssignmentType
		(
			int /* System.Int32 */ argValue
		); 	// Parameters as (long)

		void SetCompletedByGUID
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		/// <summary>
		/// The list is passed as an interface pointer; the caller and the native object then share
		/// the same list rather than separate copies.
		/// </summary>
		void SetStreamList
		(
			[In, MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskStreamList // Rt_EDMS.IEDMS_TaskStreamList
			/* Rt_EDMS.IEDMS_TaskStreamList */ argTaskStreamList
		); 	// Parameters as (Interface TaskStreamList)

		/// <summary>
		/// System parameters and ordinary parameters use the same list type but separate setters.
		/// Keep each pair (Set/Get) next to each other so their slot order stays as declared.
		/// </summary>
		void SetSystemParameters
		(
			[MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskAttributeList // Rt_EDMS.IEDMS_TaskAttributeList
			/* Rt_EDMS.IEDMS_TaskAttributeList */ argValue
		); 	// Parameters as (Interface TaskAttributeList)

		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskAttributeList // Rt_EDMS.IEDMS_TaskAttributeList
		/* Rt_EDMS.IEDMS_TaskAttributeList */ GetSystemParameters(); 	// Returns (Interface TaskAttributeList)

		void SetParameters
		(
			[MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskAttributeList // Rt_EDMS.IEDMS_TaskAttributeList
			/* Rt_EDMS.IEDMS_TaskAttributeList */ argValue
		); 	// Parameters as (Interface TaskAttributeList)

		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskAttributeList // Rt_EDMS.IEDMS_TaskAttributeList
		/* Rt_EDMS.IEDMS_TaskAttributeList */ GetParameters(); 	// Returns (Interface TaskAttributeList)

		/// <summary>
		/// The state appears both as an enum (SetTaskState) and as a numeric ID. This setter
		/// changes only the ID, and nothing here keeps the two consistent.
		/// </summary>
		void SetTaskStateID
		(
			int /* System.Int32 */ argValue
		); 	// Parameters as (long)

		int GetTaskStateID(); 	// Returns (long)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetTaskStateHRID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetObjectHRID(); 	// Returns (BSTR)

		/// <summary>
		/// Marshaled as a single byte. Any nonzero byte reads as true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetCurrentUserIsAssignee(); 	// Returns (VARIANT_BOOL)

		/// <summary>
		/// A raw double with no conversion applied here. Any date meaning must be decoded by the
		/// caller in the same way the native side encodes it.
		/// </summary>
		double GetCreatedAt(); 	// Returns (double)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCreatedByGUID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCreatedByName(); 	// Returns (BSTR)

		double GetLastModifiedAt(); 	// Returns (double)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLastModifiedByGUID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLastModifiedByName(); 	// Returns (BSTR)

		/// <summary>
		/// The name is plural, which suggests the value may combine several action flags in one
		/// enum value.
		/// </summary>
		TTaskUserActionTypes GetUserActionTypes(); 	// Returns (enum)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetTransitionGUID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetTransitionHRID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetItemGUID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetItemHRID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFolderGUID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFolderHRID(); 	// Returns (BSTR)
	}

	/// <summary>
	/// COM interop does not project base-interface members into an IUnknown vtable. The inherited
	/// list methods therefore have to be redeclared as placeholders before the members this
	/// interface adds.
	/// </summary>
	[ComVisible(true),
	Guid("985159AF-A242-41F7-9886-444B91CF72FB"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	// Rt_EDMS.IEDMS_TaskPossibleActions
	public interface IEDMS_TaskPossibleActions : IEDMS_TaskUserActionList
	{
		/// <summary>
		/// This is one of 17 placeholder slots, 0 to 16, that mirror the base list's methods in
		/// their native order. They are never called from managed code, but they must stay in this
		/// order and count, or GetAction and the members after it move to the wrong slots.
		/// </summary>
		void DoNotUse_Get_0(); 	// Reserved for interface use.

		void DoNotUse_GetCapacity_1(); 	// Reserved for interface use.

		void DoNotUse_GetCount_2(); 	// Reserved for interface use.

		void DoNotUse_Put_3(); 	// Reserved for interface use.

		void DoNotUse_SetCapacity_4(); 	// Reserved for interface use.

		void DoNotUse_SetCount_5(); 	// Reserved for interface use.

		void DoNotUse_Clear_6(); 	// Reserved for interface use.

		void DoNotUse_Delete_7(); 	// Reserved for interface use.

		void DoNotUse_Exchange_8(); 	// Reserved for interface use.

		void DoNotUse_First_9(); 	// Reserved for interface use.

		void DoNotUse_IndexOf_10(); 	// Reserved for interface use.

		void DoNotUse_Add_11(); 	// Reserved for interface use.

		void DoNotUse_Insert_12(); 	// Reserved for interface use.

		void DoNotUse_Last_13(); 	// Reserved for interface use.

		void DoNotUse_Remove_14(); 	// Reserved for interface use.

		void DoNotUse_Lock_15(); 	// Reserved for interface use.

		void DoNotUse_Unlock_16(); 	// Reserved for interface use.

		/// <summary>
		/// argi is an index into the list. Bounds are checked, if at all, only by the native
		/// implementation.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskUserAction GetAction
		(
			int argi
		); 	// Returns (Interface)

		/// <summary>
		/// argIndex receives the position of the match. Callers should rely on the returned
		/// interface, not on argIndex, to tell whether anything was found.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskUserAction FindActionByObjectGUID
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string argObjectGUID,
			out int argIndex
		); 	// Returns (Interface)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetObjectGUID(); 	// Returns (BSTR)
	}

	/// <summary>
	/// This uses the same 17-slot placeholder layout as IEDMS_TaskPossibleActions, so both must
	/// change together if the base list changes.
	/// </summary>
	[ComVisible(true),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	// Rt_EDMS.IEDMS_TaskPossibleActionsList
	public interface IEDMS_TaskPossibleActionsList : IInterfaceList
	{
		/// <summary>
		/// These placeholder slots fill the base list's vtable positions, so that PossibleActions
		/// takes slot 17.
		/// </summary>
		void DoNotUse_Get_0(); 	// Reserved for interface use.

		void DoNotUse_GetCapacity_1(); 	// Reserved for interface use.

		void DoNotUse_GetCount_2(); 	// Reserved for interface use.

		void DoNotUse_Put_3(); 	// Reserved for interface use.

		void DoNotUse_SetCapacity_4(); 	// Reserved for interface use.

		void DoNotUse_SetCount_5(); 	// Reserved for interface use.

		void DoNotUse_Clear_6(); 	// Reserved for interface use.

		void DoNotUse_Delete_7(); 	// Reserved for interface use.

		void DoNotUse_Exchange_8(); 	// Reserved for interface use.

		void DoNotUse_First_9(); 	// Reserved for interface use.

		void DoNotUse_IndexOf_10(); 	// Reserved for interface use.

		void DoNotUse_Add_11(); 	// Reserved for interface use.

		void DoNotUse_Insert_12(); 	// Reserved for interface use.

		void DoNotUse_Last_13(); 	// Reserved for interface use.

		void DoNotUse_Remove_14(); 	// Reserved for interface use.

		void DoNotUse_Lock_15(); 	// Reserved for interface use.

		void DoNotUse_Unlock_16(); 	// Reserved for interface use.

		/// <summary>
		/// Each element holds the possible actions for one object, with its object GUID available
		/// through GetObjectGUID.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskPossibleActions PossibleActions
		(
			int argi
		); 	// Returns (Interface)

		/// <summary>
		/// This is the lookup counterpart of PossibleActions. argIndex is the element's position in
		/// this list.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskPossibleActions FindPossibleActionsByObjectGUID
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string argObjectGUID,
			out int argIndex
		); 	// Returns (Interface)
	}

	/// <summary>
	/// This is a settings bag that the caller fills in and passes to the list queries. It is
	/// normally obtained from IEDMS_TaskService.CreateSearchParams.
	/// </summary>
	[ComVisible(true),
	Guid("AE6D05DE-F1D7-4BC5-9383-F7CE4F81CA05"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	// Rt_EDMS.IEDMS_TaskSearchParams
	public interface IEDMS_TaskSearchParams
	{
		void SetTaskType
		(
			[In]
			TTaskType /* Rt_EDMS.TTaskType */ argValue
		); 	// Parameters as (enum)

		/// <summary>
		/// The type name is plural, unlike TTaskType, so it can represent several states at once.
		/// </summary>
		void SetTaskStates
		(
			[In]
			TTaskStateTypes /* Rt_EDMS.TTaskStateTypes */ argValue
		); 	// Parameters as (enum)

		void SetAssigneeUserGuid
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		void SetCreatorGuid
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		/// <summary>
		/// Marshaled as one byte, matching GetForCurrentUser. Both must use the same marshaling, or
		/// the flag is read from the wrong width.
		/// </summary>
		void SetForCurrentUser
		(
			[MarshalAs(UnmanagedType.I1)]
			bool /* System.Boolean */ argValue
		); 	// Parameters as (VARIANT_BOOL)

		void SetObjectGUID
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		void SetSearchValue
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		/// <summary>
		/// Paging uses an index plus a page size. For example, index 2 with 25 items per page
		/// selects the third block of 25, assuming the index is zero-based.
		/// </summary>
		void SetPageIndex
		(
			int /* System.Int32 */ argValue
		); 	// Parameters as (long)

		void SetItemsPerPage
		(
			int /* System.Int32 */ argValue
		); 	// Parameters as (long)

		void SetConditions
		(
			[MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskAttributeList // Rt_EDMS.IEDMS_TaskAttributeList
			/* Rt_EDMS.IEDMS_TaskAttributeList */ argValue
		); 	// Parameters as (Interface TaskAttributeList)

		void SetSortField
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		void SetSortDirection
		(
			TTaskSortDirection /* Rt_EDMS.TTaskSortDirection */ argValue
		); 	// Parameters as (enum)

		/// <summary>
		/// The condition type controls how the list passed to SetConditions is combined. Setting
		/// conditions alone does not fix how they are joined.
		/// </summary>
		void SetConditionType
		(
			TTaskConditionType /* Rt_EDMS.TTaskConditionType */ argValue
		); 	// Parameters as (enum)

		TTaskType GetTaskType(); 	// Returns (enum)

		TTaskStateTypes GetTaskStates(); 	// Returns (enum)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAssigneeUserGuid(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCreatorGuid(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetForCurrentUser(); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetObjectGUID(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSearchValue(); 	// Returns (BSTR)

		int GetPageIndex(); 	// Returns (long)

		int GetItemsPerPage(); 	// Returns (long)

		/// <summary>
		/// This has no setter, so the value can only be filled in by the service during a query,
		/// not by the caller.
		/// </summary>
		int GetTotalRecords(); 	// Returns (long)

		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskAttributeList // Rt_EDMS.IEDMS_TaskAttributeList
		/* Rt_EDMS.IEDMS_TaskAttributeList */ GetConditions(); 	// Returns (Interface TaskAttributeList)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSortField(); 	// Returns (BSTR)

		TTaskSortDirection GetSortDirection(); 	// Returns (enum)

		TTaskConditionType GetConditionType(); 	// Returns (enum)
	}

	/// <summary>
	/// Most calls return a success flag together with an out string argErrorMsg. The flag and the
	/// message come back from the same call, so read the message in the same step as you check the
	/// flag.
	/// </summary>
	[ComVisible(true),
	Guid("D1B1A822-C76C-41DF-8E7C-BC4D103C2122"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	// Rt_EDMS.IEDMS_TaskService
	public interface IEDMS_TaskService
	{
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetAssignmentRules
		(
			TTaskType /* Rt_EDMS.TTaskType */ argTaskType,
			[MarshalAs(UnmanagedType.BStr)]
string /* System.String */ argObjectGUID,
			[MarshalAs(UnmanagedType.Interface)]
			out IEDMS_TaskAssignmentRuleList // Rt_EDMS.IEDMS_TaskAssignmentRuleList
			/* Rt_EDMS.IEDMS_TaskAssignmentRuleList */ argRules,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool AddAssignmentRule
		(
			[In, MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskAssignmentRule /* Rt_EDMS.IEDMS_TaskAssignmentRule */ argRule,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool AddAssignmentRules
		(
			[In, MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskAssignmentRuleList /* Rt_EDMS.IEDMS_TaskAssignmentRuleList */ argRules,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool UpdateAssignmentRule
		(
			[In, MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskAssignmentRule /* Rt_EDMS.IEDMS_TaskAssignmentRule */ argRule,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool UpdateAssignmentRules
		(
			[In, MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskAssignmentRuleList /* Rt_EDMS.IEDMS_TaskAssignmentRuleList */ argRules,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool DeleteAssignmentRule
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argRuleGUID,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		/// <summary>
		/// Several rule GUIDs travel in one BSTR. The separator format is defined by the native
		/// service, not by this declaration.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool DeleteAssignmentRules
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argRulesGUIDs,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool AddTask
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argRevisionGUID,
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argTransitionGuid,
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argDescription,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool ApproveTask
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argTaskGUID,
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argDescription,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool RejectTask
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argTaskGUID,
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argDescription,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		/// <summary>
		/// The count arrives through an out int alongside the success flag. Read argTasksCount only
		/// after checking the returned flag.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool LifecycleTasksIsExists
		(
			[MarshalAs(UnmanagedType.BStr)]
			out string /* System.String */ argErrorMsg,
			out int /* System.Int32 */ argTasksCount
		); 	// Returns (VARIANT_BOOL)

		/// <summary>
		/// argSearchParams is passed by ref, so the service may hand back an updated or different
		/// object; keep the returned reference, for example to read GetTotalRecords. The task list
		/// comes back as a generic IInterfaceList, so callers must query each element for the task
		/// interface they need.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetLifecycleTasks
		(
			[MarshalAs(UnmanagedType.Interface)]
			out IInterfaceList /* rt_basic.IInterfaceList */ argTasksItemExtList,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg,
			[MarshalAs(UnmanagedType.Interface)]
			ref IEDMS_TaskSearchParams // Rt_EDMS.IEDMS_TaskSearchParams
			/* Rt_EDMS.IEDMS_TaskSearchParams */ argSearchParams,
			[MarshalAs(UnmanagedType.I1)]
bool /* System.Boolean */ argIncludeStream
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool CancelTask
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argTaskGUID,
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argDescription,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		/// <summary>
		/// This returns actions for a single object. GetPossibleActionsList is the batch form,
		/// taking several GUIDs in one string.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetPossibleActions
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argObjectGUID,
			TTaskType /* Rt_EDMS.TTaskType */ argTaskType,
			[MarshalAs(UnmanagedType.Interface)]
			out IEDMS_TaskUserActionList // Rt_EDMS.IEDMS_TaskUserActionList
			/* Rt_EDMS.IEDMS_TaskUserActionList */ argTaskUserActionList,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetTaskStream
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argTaskGUID,
			[MarshalAs(UnmanagedType.Interface)]
			out IEDMS_TaskStreamList // Rt_EDMS.IEDMS_TaskStreamList
			/* Rt_EDMS.IEDMS_TaskStreamList */ argTaskStreamList,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskSearchParams // Rt_EDMS.IEDMS_TaskSearchParams
		/* Rt_EDMS.IEDMS_TaskSearchParams */ CreateSearchParams(); 	// Returns (Interface TaskSearchParams)

		/// <summary>
		/// argObjectGUIDs packs several GUIDs into one BSTR. The result holds one
		/// IEDMS_TaskPossibleActions per object, and each can be matched back by its GUID.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetPossibleActionsList
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argObjectGUIDs,
			TTaskType /* Rt_EDMS.TTaskType */ argTaskType,
			[MarshalAs(UnmanagedType.Interface)]
			out IEDMS_TaskPossibleActionsList // Rt_EDMS.IEDMS_TaskPossibleActionsList
			/* Rt_EDMS.IEDMS_TaskPossibleActionsList */ argPossibleActionsList,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		/// <summary>
		/// This is also passed by ref, for the same reason as in GetLifecycleTasks.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetPartRequestTasks
		(
			[MarshalAs(UnmanagedType.Interface)]
			out IInterfaceList /* rt_basic.IInterfaceList */ argTasksItemExtList,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg,
			[MarshalAs(UnmanagedType.Interface)]
			ref IEDMS_TaskSearchParams // Rt_EDMS.IEDMS_TaskSearchParams
			/* Rt_EDMS.IEDMS_TaskSearchParams */ argSearchParams
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskBase /* Rt_EDMS.IEDMS_TaskBase */ CreateTaskBase(); 	// Returns (Interface)

		[return: MarshalAs(UnmanagedType.I1)]
		bool AddTaskBase
		(
			[In, MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskBase // Rt_EDMS.IEDMS_TaskBase
			/* Rt_EDMS.IEDMS_TaskBase */ argTaskBase,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool UpdateTaskBase
		(
			[In, MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskBase // Rt_EDMS.IEDMS_TaskBase
			/* Rt_EDMS.IEDMS_TaskBase */ argTaskBase,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		/// <summary>
		/// The source object is passed in, and the result arrives as a separate out interface. Use
		/// argTaskBaseExtResult afterwards, not the source object.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool AddTaskBaseExt
		(
			[In, MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskBase // Rt_EDMS.IEDMS_TaskBase
			/* Rt_EDMS.IEDMS_TaskBase */ argTaskBaseSource,
			[MarshalAs(UnmanagedType.Interface)]
			out IEDMS_TaskExt // Rt_EDMS.IEDMS_TaskExt
			/* Rt_EDMS.IEDMS_TaskExt */ argTaskBaseExtResult,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool UpdateTaskBaseExt
		(
			[In, MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskBase // Rt_EDMS.IEDMS_TaskBase
			/* Rt_EDMS.IEDMS_TaskBase */ argTaskBaseSource,
			[MarshalAs(UnmanagedType.Interface)]
			out IEDMS_TaskExt // Rt_EDMS.IEDMS_TaskExt
			/* Rt_EDMS.IEDMS_TaskExt */ argTaskBaseExtResult,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		/// <summary>
		/// The get and set calls use the same IEDMS_TaskStateList type, so a list read here can be
		/// edited and written back through SetCustomStates.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetCustomStates
		(
			[MarshalAs(UnmanagedType.Interface)]
			out IEDMS_TaskStateList // Rt_EDMS.IEDMS_TaskStateList
			/* Rt_EDMS.IEDMS_TaskStateList */ argTaskStateList,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool SetCustomStates
		(
			[In, MarshalAs(UnmanagedType.Interface)]
			IEDMS_TaskStateList // Rt_EDMS.IEDMS_TaskStateList
			/* Rt_EDMS.IEDMS_TaskStateList */ argCustomStates,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetAttachmentsList
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argTaskGUID,
			[MarshalAs(UnmanagedType.Interface)]
			out IEDMS_DictionaryWideString // Rt_EDMS.IEDMS_DictionaryWideString
			/* Rt_EDMS.IEDMS_DictionaryWideString */ argFileList,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetAllowedAssigns
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argTaskGUID,
			[In]
			TTaskType /* Rt_EDMS.TTaskType */ argTaskType,
			[MarshalAs(UnmanagedType.Interface)]
			out IEDMS_TaskAllowedAssigns // Rt_EDMS.IEDMS_TaskAllowedAssigns
			/* Rt_EDMS.IEDMS_TaskAllowedAssigns */ argAllowedAssigns,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		[return: MarshalAs(UnmanagedType.I1)]
		bool AddComment
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argTaskGUID,
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argMessage,
			[MarshalAs(UnmanagedType.BStr)]
out string /* System.String */ argErrorMsg
		); 	// Returns (VARIANT_BOOL)

		/// <summary>
		/// The parameter name is spelled argAtachGuid. Only the slot position and type matter to
		/// COM, but keep the name as is for callers that use named arguments.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDownloadAttachmentURL
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string /* System.String */ argAtachGuid
		); 	// Returns (BSTR)

		/// <summary>
		/// The begin-upload and upload URLs are separate slots. They must stay in this order,
		/// directly after GetDownloadAttachmentURL.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBeginUploadAttachmentURL(); 	// Returns (BSTR)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUploadAttachmentURL(); 	// Returns (BSTR)
	}

	[ComVisible(true),
	Guid("D42283DE-8EA5-4966-846C-74DF5020EE56"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	// Rt_EDMS.IEDMS_TaskState
	public interface IEDMS_TaskState
	{
		int GetID(); 	// Returns (long)

		void SetID
		(
			int /* System.Int32 */ argValue
		); 	// Parameters as (long)

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHRID(); 	// Returns (BSTR)

		void SetHRID
		(
			[MarshalAs(UnmanagedType.BStr)]
string /* System.String */ argValue
		); 	// Parameters as (BSTR)

		/// <summary>
		/// The state type is a plain int here, not the TTaskStateType enum, so no enum range
		/// applies.
		/// </summary>
		int GetStateType(); 	// Returns (long)

		void SetStateType
		(
			int /* System.Int32 */ argValue
		); 	// Parameters as (long)

		/// <summary>
		/// This is a numeric sort key. Lists are ordered by it only where the service or caller
		/// chooses to sort.
		/// </summary>
		int GetSorting(); 	// Returns (long)

		void SetSorting
		(
			int /* System.Int32 */ argValue
		); 	// Parameters as (long)
	}

	/// <summary>
	/// This uses the same 17 placeholder slots as the other lists, so that GetTaskState lands on
	/// slot 17.
	/// </summary>
	[ComVisible(true),
	Guid("7E89E1E9-C36B-4A2F-AE0F-47F781F50E33"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	// Rt_EDMS.IEDMS_TaskStateList
	public interface IEDMS_TaskStateList : IInterfaceList
	{
		/// <summary>
		/// Placeholder slots reserve the base list's vtable positions. Never call them, and do not
		/// remove them.
		/// </summary>
		void DoNotUse_Get_0(); 	// Reserved for interface use.

		void DoNotUse_GetCapacity_1(); 	// Reserved for interface use.

		void DoNotUse_GetCount_2(); 	// Reserved for interface use.

		void DoNotUse_Put_3(); 	// Reserved for interface use.

		void DoNotUse_SetCapacity_4(); 	// Reserved for interface use.

		void DoNotUse_SetCount_5(); 	// Reserved for interface use.

		void DoNotUse_Clear_6(); 	// Reserved for interface use.

		void DoNotUse_Delete_7(); 	// Reserved for interface use.

		void DoNotUse_Exchange_8(); 	// Reserved for interface use.

		void DoNotUse_First_9(); 	// Reserved for interface use.

		void DoNotUse_IndexOf_10(); 	// Reserved for interface use.

		void DoNotUse_Add_11(); 	// Reserved for interface use.

		void DoNotUse_Insert_12(); 	// Reserved for interface use.

		void DoNotUse_Last_13(); 	// Reserved for interface use.

		void DoNotUse_Remove_14(); 	// Reserved for interface use.

		void DoNotUse_Lock_15(); 	// Reserved for interface use.

		void DoNotUse_Unlock_16(); 	// Reserved for interface use.

		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskState GetTaskState
		(
			int argi
		); 	// Returns (Interface)

		/// <summary>
		/// The lookup is by HRID string. FindTaskStateByID below is the numeric lookup, and both
		/// report the position through argIndex.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskState FindTaskStateByHRID
		(
			[In, MarshalAs(UnmanagedType.BStr)]
			string argHRID,
			out int argIndex
		); 	// Returns (Interface)

		[return: MarshalAs(UnmanagedType.Interface)]
		IEDMS_TaskState FindTaskStateByID
		(
			[In]
			int argID,
			out int argIndex
		); 	// Returns (Interface)
	}

}
