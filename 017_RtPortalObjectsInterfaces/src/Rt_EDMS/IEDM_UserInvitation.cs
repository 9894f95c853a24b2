/*
 * COM contract for an object that holds an e-mail string and an edit flag, each exposed as a
 * getter and setter pair on top of the IEDM_Object base.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("3D6A9BE7-AA70-457B-8A96-0A42357E169A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IEDM_UserInvitation : IEDM_Object
    {
        /// <summary>
        /// Base members are redeclared with new so that their vtable slots come first, in the
        /// base's order, ahead of the e-mail and flag accessors.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IEDM_Object Replicate();
        new void CopyTo([MarshalAs(UnmanagedType.Interface), In] IEDM_Object argObject);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEmail();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCanEdit();
        void SetEmail([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCanEdit([MarshalAs(UnmanagedType.I1), In] bool argValue);
    }
}
