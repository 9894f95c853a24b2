/*
 * Declares COM interfaces that let managed code call a native task-management object model through
 * IUnknown vtables. Four of them are typed lists of task-assignment rule groups, group data, rules
 * and task attributes. They inherit rt_basic.IInterfaceList and add typed access, lookup by GUID
 * string, creation and cloning. IEDMS_TaskBase holds a task's identifiers, state, type, assignee,
 * stream list and parameter lists. IEDMS_TaskBaseExt, IEDMS_TaskExt and IEDMS_TaskLifeCycleRequest
 * repeat the IEDMS_TaskBase slots and then add their own members. The native side binds every call
 * by vtable position, so member order, signatures and Guid values must stay exactly as declared.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
  #pragma warning disable 1591
  /// <summary>
  /// The Guid is the interface ID that QueryInterface uses to obtain this interface from the native
  /// object. InterfaceIsIUnknown makes calls go straight through vtable slots with no IDispatch
  /// name lookup, so the declaration order of the members below is the binding contract.
  /// </summary>
  [ComVisible(true)]
  [Guid("8682A532-8938-49BB-BA18-EFBAA90A82B4")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEDMS_TaskAssignmentRuleGroupDataList : rt_basic.IInterfaceList
  {
      /// <summary>
      /// The seventeen DoNotUse members are position holders. In a vtable interface, .NET places
      /// only the methods declared in the interface itself after QueryInterface, AddRef and
      /// Release. These entries therefore fill slots 3 to 19 in the order their suffixes 0 to 16
      /// show. That puts Clone at slot 20. Removing or reordering one would shift every later call
      /// onto the wrong native method. Callers use the typed methods below instead.
      /// </summary>
      void DoNotUse_Get_0();
      void DoNotUse_GetCapacity_1();
      void DoNotUse_GetCount_2();
      void DoNotUse_Put_3();
      void DoNotUse_SetCapacity_4();
      void DoNotUse_SetCount_5();
      void DoNotUse_Clear_6();
      void DoNotUse_Delete_7();
      void DoNotUse_Exchange_8();
      void DoNotUse_First_9();
      void DoNotUse_IndexOf_10();
      void DoNotUse_Add_11();
      void DoNotUse_Insert_12();
      void DoNotUse_Last_13();
      void DoNotUse_Remove_14();
      void DoNotUse_Lock_15();
      void DoNotUse_Unlock_16();
      /// <summary>
      /// Returns a second list of the same interface type, marshaled as a COM interface pointer
      /// that the runtime wraps.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRuleGroupDataList Clone();
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRuleGroupData GetGroupData(int argi);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRuleGroupData FindGroupData([MarshalAs(UnmanagedType.BStr), In] string argGUID, out int argIndex);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRuleGroupData NewGroupData(out int argIndex);
  }
  /// <summary>
  /// Same slot layout as the group data list: seventeen position holders, then Clone at slot 20,
  /// then typed access to rule groups by index, by GUID and by creation.
  /// </summary>
  [ComVisible(true)]
  [Guid("1E4F2FF6-899D-4285-9ACB-FB12FCB4D8F1")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEDMS_TaskAssignmentRuleGroupList : rt_basic.IInterfaceList
  {
      void DoNotUse_Get_0();
      void DoNotUse_GetCapacity_1();
      void DoNotUse_GetCount_2();
      void DoNotUse_Put_3();
      void DoNotUse_SetCapacity_4();
      void DoNotUse_SetCount_5();
      void DoNotUse_Clear_6();
      void DoNotUse_Delete_7();
      void DoNotUse_Exchange_8();
      void DoNotUse_First_9();
      void DoNotUse_IndexOf_10();
      void DoNotUse_Add_11();
      void DoNotUse_Insert_12();
      void DoNotUse_Last_13();
      void DoNotUse_Remove_14();
      void DoNotUse_Lock_15();
      void DoNotUse_Unlock_16();
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRuleGroupList Clone();
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRuleGroup GetRuleGroup(int argi);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRuleGroup FindRuleGroup([MarshalAs(UnmanagedType.BStr), In] string argGUID, out int argIndex);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRuleGroup NewRuleGroup(out int argIndex);
  }
  /// <summary>
  /// Rule list with the same seventeen-slot prefix. Its typed members add rule creation with or
  /// without an object GUID and task type, and lookup by either rule GUID or object GUID.
  /// </summary>
  [ComVisible(true)]
  [Guid("3510960F-EA0A-41C6-8A95-FC9A2CD67198")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEDMS_TaskAssignmentRuleList : rt_basic.IInterfaceList
  {
      void DoNotUse_Get_0();
      void DoNotUse_GetCapacity_1();
      void DoNotUse_GetCount_2();
      void DoNotUse_Put_3();
      void DoNotUse_SetCapacity_4();
      void DoNotUse_SetCount_5();
      void DoNotUse_Clear_6();
      void DoNotUse_Delete_7();
      void DoNotUse_Exchange_8();
      void DoNotUse_First_9();
      void DoNotUse_IndexOf_10();
      void DoNotUse_Add_11();
      void DoNotUse_Insert_12();
      void DoNotUse_Last_13();
      void DoNotUse_Remove_14();
      void DoNotUse_Lock_15();
      void DoNotUse_Unlock_16();
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRuleList Clone();
      /// <summary>
      /// This NewRule takes no arguments besides the out position.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRule NewRule(out int argIndex);
      /// <summary>
      /// The two NewRule overloads are separate vtable slots in declaration order, because a vtable
      /// interface binds by position, not by name. Their relative order must stay as written. This
      /// overload also sets the rule's object GUID and task type, and the enum is passed as its
      /// underlying integer value.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRule NewRule([MarshalAs(UnmanagedType.BStr), In] string argObjectGUID, TTaskType argTaskType, out int argIndex);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRule GetRule(int argi);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRule FindRule([MarshalAs(UnmanagedType.BStr), In] string argGUID, out int argIndex);
      /// <summary>
      /// Searches by the GUID of the object the rule applies to, which FindRule does not do, since
      /// FindRule takes the rule's own GUID. Both return the match's position through argIndex.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAssignmentRule FindRuleByObjectGUID([MarshalAs(UnmanagedType.BStr), In] string argObjectGUID, out int argIndex);
  }
  /// <summary>
  /// List of named task attributes, used for a task's system parameters, parameters and additional
  /// fields. It has the same position-holder prefix, so Clone is at slot 20.
  /// </summary>
  [ComVisible(true)]
  [Guid("45BAF75A-5BAE-4C6D-9D97-92AE17A15BAC")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEDMS_TaskAttributeList : rt_basic.IInterfaceList
  {
      void DoNotUse_Get_0();
      void DoNotUse_GetCapacity_1();
      void DoNotUse_GetCount_2();
      void DoNotUse_Put_3();
      void DoNotUse_SetCapacity_4();
      void DoNotUse_SetCount_5();
      void DoNotUse_Clear_6();
      void DoNotUse_Delete_7();
      void DoNotUse_Exchange_8();
      void DoNotUse_First_9();
      void DoNotUse_IndexOf_10();
      void DoNotUse_Add_11();
      void DoNotUse_Insert_12();
      void DoNotUse_Last_13();
      void DoNotUse_Remove_14();
      void DoNotUse_Lock_15();
      void DoNotUse_Unlock_16();
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAttributeList Clone();
      /// <summary>
      /// Creates an attribute from a name and a value, both passed as BSTRs, and reports its
      /// position through argIndex.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAttribute NewAttribute([MarshalAs(UnmanagedType.BStr), In] string argName, [MarshalAs(UnmanagedType.BStr), In] string argValue, out int argIndex);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAttribute GetAttribute(int argi);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAttribute FindAttribute([MarshalAs(UnmanagedType.BStr), In] string argGUID, out int argIndex);
  }
  /// <summary>
  /// Has no base list, so its first member, GetGUID, sits directly after the three IUnknown slots
  /// at slot 3. Its 26 members fill slots 3 to 28.
  /// </summary>
  [ComVisible(true)]
  [Guid("5BD009B5-9A4C-4BE9-9D3B-71B6B27AEE7B")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEDMS_TaskBase
  {
      /// <summary>
      /// Each BStr return is a string allocated by the native side; the marshaler converts it to a
      /// managed string and frees the BSTR.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetGUID();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetHRID();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetObjectGUID();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetDescription();
      /// <summary>
      /// TTaskStateType and TTaskType cross the boundary as their underlying integer values, so the
      /// enum values must match the native numbering.
      /// </summary>
      TTaskStateType GetTaskState();
      TTaskType GetTaskType();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetAssigneeGUID();
      /// <summary>
      /// Assignment type is a raw int here, with no enum type attached.
      /// </summary>
      int GetAssignmentType();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetCompletedByGUID();
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskStreamList GetStreamList();
      void SetGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      void SetHRID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      void SetObjectGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      void SetDescription([MarshalAs(UnmanagedType.BStr), In] string argValue);
      void SetTaskState(TTaskStateType argValue);
      void SetTaskType(TTaskType argValue);
      void SetAssigneeGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      void SetAssignmentType(int argValue);
      void SetCompletedByGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      /// <summary>
      /// Passes an interface pointer in.
      /// </summary>
      void SetStreamList([MarshalAs(UnmanagedType.Interface), In] IEDMS_TaskStreamList argTaskStreamList);
      void SetSystemParameters([MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAttributeList argValue);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAttributeList GetSystemParameters();
      void SetParameters([MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAttributeList argValue);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAttributeList GetParameters();
      /// <summary>
      /// Task state can be read and written as a TTaskStateType through GetTaskState and
      /// SetTaskState, or as an int through these two members.
      /// </summary>
      void SetTaskStateID(int argValue);
      int GetTaskStateID();
  }
  /// <summary>
  /// .NET does not carry base interface methods into a derived vtable interface. This interface
  /// therefore repeats all 26 IEDMS_TaskBase members with new, in exactly the base order, so slots
  /// 3 to 28 match the base layout. Any change to IEDMS_TaskBase must be mirrored here.
  /// </summary>
  [ComVisible(true)]
  [Guid("974942A3-6B61-4E70-B4AB-2D29D0628E90")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEDMS_TaskBaseExt : IEDMS_TaskBase
  {
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetGUID();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetHRID();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetObjectGUID();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetDescription();
      new TTaskStateType GetTaskState();
      new TTaskType GetTaskType();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetAssigneeGUID();
      new int GetAssignmentType();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetCompletedByGUID();
      [return: MarshalAs(UnmanagedType.Interface)]
      new IEDMS_TaskStreamList GetStreamList();
      new void SetGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetHRID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetObjectGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetDescription([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetTaskState(TTaskStateType argValue);
      new void SetTaskType(TTaskType argValue);
      new void SetAssigneeGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetAssignmentType(int argValue);
      new void SetCompletedByGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetStreamList([MarshalAs(UnmanagedType.Interface), In] IEDMS_TaskStreamList argTaskStreamList);
      new void SetSystemParameters([MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAttributeList argValue);
      [return: MarshalAs(UnmanagedType.Interface)]
      new IEDMS_TaskAttributeList GetSystemParameters();
      new void SetParameters([MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAttributeList argValue);
      [return: MarshalAs(UnmanagedType.Interface)]
      new IEDMS_TaskAttributeList GetParameters();
      new void SetTaskStateID(int argValue);
      new int GetTaskStateID();
      /// <summary>
      /// The first member this interface adds, at slot 29. The members after it follow in order up
      /// to slot 40.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetTaskStateHRID();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetObjectHRID();
      /// <summary>
      /// I1 marshals the bool as a single byte, not the default four-byte Win32 BOOL. The native
      /// return type must be one byte wide.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetCurrentUserIsAssignee();
      /// <summary>
      /// The creation and modification times are returned as doubles; the repeated pairs below
      /// return the GUID and the name of the user involved.
      /// </summary>
      double GetCreatedAt();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetCreatedByGUID();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetCreatedByName();
      double GetLastModifiedAt();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetLastModifiedByGUID();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetLastModifiedByName();
      /// <summary>
      /// Returns the user action types as a TTaskUserActionTypes value, passed as its underlying
      /// integer.
      /// </summary>
      TTaskUserActionTypes GetUserActionTypes();
  }
  /// <summary>
  /// Repeats the 26 base slots with new for the same layout reason as IEDMS_TaskBaseExt. It then
  /// adds an attribute list of additional fields at slots 29 and 30.
  /// </summary>
  [ComVisible(true)]
  [Guid("C52160DE-935F-4794-A13F-5D46E812251A")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEDMS_TaskExt : IEDMS_TaskBase
  {
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetGUID();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetHRID();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetObjectGUID();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetDescription();
      new TTaskStateType GetTaskState();
      new TTaskType GetTaskType();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetAssigneeGUID();
      new int GetAssignmentType();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetCompletedByGUID();
      [return: MarshalAs(UnmanagedType.Interface)]
      new IEDMS_TaskStreamList GetStreamList();
      new void SetGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetHRID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetObjectGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetDescription([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetTaskState(TTaskStateType argValue);
      new void SetTaskType(TTaskType argValue);
      new void SetAssigneeGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetAssignmentType(int argValue);
      new void SetCompletedByGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetStreamList([MarshalAs(UnmanagedType.Interface), In] IEDMS_TaskStreamList argTaskStreamList);
      new void SetSystemParameters([MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAttributeList argValue);
      [return: MarshalAs(UnmanagedType.Interface)]
      new IEDMS_TaskAttributeList GetSystemParameters();
      new void SetParameters([MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAttributeList argValue);
      [return: MarshalAs(UnmanagedType.Interface)]
      new IEDMS_TaskAttributeList GetParameters();
      new void SetTaskStateID(int argValue);
      new int GetTaskStateID();
      /// <summary>
      /// This setter at slot 29 and GetAdditionalFields at slot 30 exchange an
      /// IEDMS_TaskAttributeList interface pointer.
      /// </summary>
      void SetAdditionalFields([MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAttributeList argValue);
      [return: MarshalAs(UnmanagedType.Interface)]
      IEDMS_TaskAttributeList GetAdditionalFields();
  }
  /// <summary>
  /// Repeats the 26 base slots, then adds a transition GUID getter at slot 29 and setter at slot
  /// 30. The Guid differs from the two Ext interfaces, so QueryInterface selects this layout.
  /// </summary>
  [ComVisible(true)]
  [Guid("66230514-4837-42DF-81D9-3F5C20A4888D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEDMS_TaskLifeCycleRequest : IEDMS_TaskBase
  {
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetGUID();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetHRID();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetObjectGUID();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetDescription();
      new TTaskStateType GetTaskState();
      new TTaskType GetTaskType();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetAssigneeGUID();
      new int GetAssignmentType();
      [return: MarshalAs(UnmanagedType.BStr)]
      new string GetCompletedByGUID();
      [return: MarshalAs(UnmanagedType.Interface)]
      new IEDMS_TaskStreamList GetStreamList();
      new void SetGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetHRID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetObjectGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetDescription([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetTaskState(TTaskStateType argValue);
      new void SetTaskType(TTaskType argValue);
      new void SetAssigneeGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetAssignmentType(int argValue);
      new void SetCompletedByGUID([MarshalAs(UnmanagedType.BStr), In] string argValue);
      new void SetStreamList([MarshalAs(UnmanagedType.Interface), In] IEDMS_TaskStreamList argTaskStreamList);
      new void SetSystemParameters([MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAttributeList argValue);
      [return: MarshalAs(UnmanagedType.Interface)]
      new IEDMS_TaskAttributeList GetSystemParameters();
      new void SetParameters([MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAttributeList argValue);
      [return: MarshalAs(UnmanagedType.Interface)]
      new IEDMS_TaskAttributeList GetParameters();
      new void SetTaskStateID(int argValue);
      new int GetTaskStateID();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetTransitionGUID();
      /// <summary>
      /// Unlike the base setters, this parameter has no explicit In, but a by-value BSTR parameter
      /// is marshaled in only by default, so the call behaves the same.
      /// </summary>
      void SetTransitionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
  }

  #pragma warning restore 1591
}
