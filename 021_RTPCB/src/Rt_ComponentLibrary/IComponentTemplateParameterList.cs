/*
 * Holds template parameters over COM. Add, Remove and Clear edit the set, and Contains tests an
 * entry by interface reference. Get takes a 32-bit index, and GetCount reports the size.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("BD6E3384-5905-4E17-9AC2-B6623FA915C4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplateParameterList : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		void Add([MarshalAs(UnmanagedType.Interface)] IComponentTemplateParameter argParameter);
		void Remove([MarshalAs(UnmanagedType.Interface)] IComponentTemplateParameter argParameter);
		void Clear();
		[return: MarshalAs(UnmanagedType.I1)]
		bool Contains([MarshalAs(UnmanagedType.Interface)] IComponentTemplateParameter argParameter);
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateParameter Get(int argI);
		int GetCount();
	}
}
