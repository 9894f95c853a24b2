/*
 * Declares the COM contract for the top-level script result. It has the shared result fields, a
 * list of IEDM_ScriptAtomicGroupResult records managed by index, a lookup of a group by HRID
 * string, and a task GUID kept as a BSTR. Each group in turn holds command results, which gives a
 * result, group and command tree.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS;

[ComVisible(true)]
[Guid("839A7E8D-FE16-43B9-92A1-2E6AB130A06F")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IEDM_ScriptResult : IEDM_Result, IEDM_Object
{
    /// <summary>
    /// Inherited members are repeated here, so the vtable layout comes from this declaration alone.
    /// Moving any member shifts every later slot.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IEDM_Object Replicate();
    void CopyTo(
        [MarshalAs(UnmanagedType.Interface)]
            IEDM_Object argObject);
    void SetMessage(
        [In]
            [MarshalAs(UnmanagedType.BStr)]
                String argValue);
    void SetSuccess(
        [In]
            [MarshalAs(UnmanagedType.I1)]
                Boolean argValue);
    [return: MarshalAs(UnmanagedType.BStr)]
    new String GetMessage();
    [return: MarshalAs(UnmanagedType.I1)]
    new Boolean GetSuccess();
    void SetError(
        [In]
            [MarshalAs(UnmanagedType.BStr)]
                String argMessage);
    void SetFaultCode(
        [In]
            [MarshalAs(UnmanagedType.BStr)]
                String argValue);
    [return: MarshalAs(UnmanagedType.BStr)]
    new String GetFaultCode();
    Int32 GetAtomicGroupCount();
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_ScriptAtomicGroupResult GetAtomicGroup(
        Int32 argIndex);
    void SetAtomicGroup(
        Int32 argIndex,
        [MarshalAs(UnmanagedType.Interface)]
            IEDM_ScriptAtomicGroupResult argRecord);
    void DeleteAtomicGroup(
        Int32 argIndex);
    void AddAtomicGroup(
        [MarshalAs(UnmanagedType.Interface)]
            IEDM_ScriptAtomicGroupResult argRecord);
    void ClearAtomicGroups();
    /// <summary>
    /// The HRID argument is marshaled as a BSTR, the same string type that
    /// IEDM_ScriptAtomicGroupResult.GetHRID returns.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_ScriptAtomicGroupResult GetAtomicGroupByHRID(
        [In]
            [MarshalAs(UnmanagedType.BStr)]
                String argHRID);
    /// <summary>
    /// The task GUID is passed as a BSTR string, not as a System.Guid.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetTaskGUID();
    void SetTaskGUID(
        [In]
            [MarshalAs(UnmanagedType.BStr)]
                String argTaskGUID);
} // IEDM_ScriptResult
