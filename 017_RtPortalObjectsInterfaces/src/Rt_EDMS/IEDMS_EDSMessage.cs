/*
 * Read-only COM view of one message. The identifier, queue, channel, channel ID and content come
 * back as BSTRs, and the two timing values come back as plain numbers. Every member is a getter,
 * so nothing on this interface changes the message.
 */
namespace Rt_EDMS
{
    [System.Runtime.InteropServices.GuidAttribute("9E15C205-13B1-4830-8731-2A23FD7C5CD1")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEDMS_EDSMessage
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetID();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetQueueID();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetChannel();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetChannelID();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetContent();
        /// <summary>
        /// GetSentTime returns a double and GetDelayTime returns an int. This declaration fixes
        /// neither their units nor their reference point, so check the implementation before
        /// combining or comparing the two.
        /// </summary>
        double GetSentTime();
        int GetDelayTime();
    }

}
