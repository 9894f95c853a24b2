/*
 * Receives rule-check results from native code, either one IPCB_DRCResult at a time or a batch in
 * an IInterfaceList, with BeginUpdate, EndUpdate and ClearBinaryResults as argument-free calls.
 */
using Melnotro;
using rt_basic;
using System;
using System.Runtime.InteropServices;
namespace RT_PCB
{
	[Guid("3CC62BBF-4A4B-47AF-B7AF-6153C8D1D6B1")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IRuleCheckNotificationHandler
	{
		void HandleNotification([In] [MarshalAs(UnmanagedType.Interface)] IPCB_DRCResult argDRCResult);

		void BatchHandleNotifications([In] [MarshalAs(UnmanagedType.Interface)] IInterfaceList argDRCResultList);

		void BeginUpdate();

		void EndUpdate();

		void ClearBinaryResults();
	}
}
