/*
 * Declares the COM contract for a result record. It carries a message, a success flag, a fault
 * code and an HRID string, and it holds a list of IEDM_ScriptCommandResult records that are edited
 * by index. The interface is IUnknown-based, so callers reach it through its vtable and the member
 * order and Guid must not change.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS;

[ComVisible(true)]
[Guid("53BB119E-E743-45FB-8939-F5B89A0C710B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IEDM_ScriptAtomicGroupResult : IEDM_Result, IEDM_Object
{
/// <summary>
/// Inherited members are declared again with new so that they get slots in this interface's own
/// vtable, because COM interop does not carry the base interface slots over.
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
/// <summary>
/// UnmanagedType.I1 sends the flag as a one-byte value instead of the default four-byte Win32 BOOL.
/// </summary>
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
void SetHRID(
[In]
[MarshalAs(UnmanagedType.BStr)]
    String argValue);
[return: MarshalAs(UnmanagedType.BStr)]
    String GetHRID();
Int32 GetCommandCount();
[return: MarshalAs(UnmanagedType.Interface)]
    IEDM_ScriptCommandResult GetCommand(
Int32 argIndex);
void SetCommand(
Int32 argIndex,
[MarshalAs(UnmanagedType.Interface)]
    IEDM_ScriptCommandResult argRecord);
void DeleteCommand(
Int32 argIndex);
void AddCommand(
[MarshalAs(UnmanagedType.Interface)]
    IEDM_ScriptCommandResult argRecord);
void ClearCommands();
} // IEDM_ScriptAtomicGroupResult
