/*
 * Callback that receives a job handle, a notification kind and a StringBuilder marshaled as a
 * UTF-16 buffer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_Outputs
{
  public delegate void TNotificationCallBack(IntPtr JobHandle, TOutputNotificationKind NotificationKind, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder Data);
}
