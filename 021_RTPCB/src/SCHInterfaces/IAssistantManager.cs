/*
 * Declares a one-method IUnknown-based COM interface through which a caller passes an assistant
 * notification object to its implementer.
 */
using System;
using System.Runtime.InteropServices;
using RT_SafeInterfaceList;

namespace SCHInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("C465793D-A5D8-47C7-93BA-9BDE4775EE8C")]
	public interface IAssistantManager
	{
		void Notify([In][MarshalAs(UnmanagedType.Interface)] IAssistantNotification argNotification);
	}
}
