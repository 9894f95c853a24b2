/*
 * In-use state of one document: its path, the states of the users tied to it, and a one-byte
 * conflict flag.
 */
using RT_CommonInterfaces;

namespace Rt_EDMS
{
    [System.Runtime.InteropServices.GuidAttribute("25175C2C-5452-46BB-A802-C7E614211EF4")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEDMS_InUseDocumentState
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetPath();
        /// <summary>
        /// User states come back as the general IInterfaces collection from RT_CommonInterfaces, so
        /// this signature does not fix the element type.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IInterfaces GetUserStates();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HasConflict();
    }

}
