/*
 * Reads and writes native routing options through COM: per-layer flags keyed by a UInt32 id, a
 * signal-layers-only flag, a Clear call and string values by key. Its methods bind to vtable slots
 * in declaration order.
 */
using System;
using System.Runtime.InteropServices;


namespace RT_PCB
{
[ComVisible(true),
Guid("94C123E5-20D8-4932-9D75-B6BC99799944"),
InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IPCB_BoardRoutingOptions
{
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_UseLayer(UInt32 argId);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_ShowSignalLayersOnly();
	void SetState_UseLayer(UInt32 argId, [MarshalAs(UnmanagedType.I1)]bool argValue);
	void SetState_ShowSignalLayersOnly([MarshalAs(UnmanagedType.I1)]bool argValue);
	void Clear();
	string GetState_Value(string argKey);
	void SetState_Value(string argKey, string argValue);
}

}
