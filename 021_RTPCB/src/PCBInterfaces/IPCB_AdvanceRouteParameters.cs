/*
 * Declares a read-only IUnknown-based COM interface that returns single- and multi-route start
 * primitives, a route count and two unsigned 32-bit timestamps.
 */
namespace PCBInterfaces
{

	using RT_PCB;
	using System.Runtime.InteropServices;

	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("2FB76A8A-FBEC-40EA-A58E-5FE0974E9788")]
	public interface IPCB_AdvanceRouteParameters
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Primitive GetSingleRouteStartPrimitive();
		uint GetLastHardCommitTimeStamp();
		uint GetStartChangeTimeStamp();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Group GetMultiRouteStartPrimitives();
		int GetMultiRoutesCount();
	}
}
