/*
 * Exposes a native union manager to .NET through COM, with each method bound to a vtable slot in
 * declaration order. Primitives, lists and smart unions cross as interface pointers. Union indexes
 * cross as plain 32-bit ints, which the managed side passes through without checking.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
using Basic;

namespace RT_PCB
{
[ComVisible(true),
Guid("8FFBBF46-B3BE-49D1-9FB8-F05FAA33D0CE"),
InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IPCB_BoardUnionManager
{
	void AddPrimitiveToUnion(int argUnionIndex, [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argPrimitive);
	int FindUnusedUnionIndex();
	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_SmartUnionObject GetSmartUnionByIndex([In]int argUnionIndex);
	int GetUnusedUnionIndexForSmartUnion([In]TSmartUnionObjectType argUnionID);
	/// <summary>
	/// The list crosses as an interface pointer marshalled toward native code only. argCreateName
	/// is a one-byte bool like the other flags in these interfaces.
	/// </summary>
	int CreateUnionForObjects([In][MarshalAs(UnmanagedType.Interface)]IInterfaceList argPrimList, TSmartUnionObjectType argUnionType, [MarshalAs(UnmanagedType.I1)]bool argCreateName);
void DirectAddPrimitiveToUnion(int argUnionIndex, [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argPrimitive);
}

}
