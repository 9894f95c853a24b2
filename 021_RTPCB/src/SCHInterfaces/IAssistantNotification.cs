/*
 * Declares a COM interface whose only member returns a notification's integer code.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("38122125-D89D-40C4-9B5E-A8D2FBFB186F")]
	public interface IAssistantNotification
	{
		int GetState_Code();
	}
}
