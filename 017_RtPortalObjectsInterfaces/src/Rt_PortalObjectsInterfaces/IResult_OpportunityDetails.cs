/*
 * Declares the COM contract for an opportunity details result. It holds the shared success flag
 * and message plus one list of IPRT_Opportunity entries, which can be counted, read by index,
 * cleared, added to and deleted by index.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E7623049-E74B-439F-81D3-45C3AB3DF3C9")]
    public interface IResult_OpportunityDetails : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] [In] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        int GetOpportunitysCount();
        /// <summary>
        /// GetOpportunitys returns the typed IPRT_Opportunity, while AddOpportunitys accepts
        /// entries as the general IPortalObject.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_Opportunity GetOpportunitys(int argIndex);
        void ClearOpportunitys();
        void AddOpportunitys([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argP);
        void DeleteOpportunitys(int argIndex);
    }

}    // Rt_PortalObjectsInterfaces
