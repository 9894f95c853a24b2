/*
 * Declares a COM-visible, IUnknown-based interface for one check-item record, exposed as setters
 * and getters. Its first twelve members recur in the same order in the other record interfaces
 * here: the object members, two dates, a GUID and an owner GUID. Six string fields specific to
 * this record follow, with all six setters listed before their getters.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [Guid("71A59570-175D-48F7-84DC-22DB85229C8D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface  IULB_ActionCheckItem: IPRT_Object
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();

        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();

        /// <summary>
        /// Dates travel as plain 8-byte doubles with no marshaling attribute. Interop passes the
        /// number unchanged, and both ends must agree on what it encodes.
        /// </summary>
        void SetLastModifiedDate(double argValue);

        void SetLastRefreshed(double argValue);

        /// <summary>
        /// Identifiers here are BSTR strings rather than System.Guid, so no format check happens at
        /// the interop boundary.
        /// </summary>
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        double GetLastModifiedDate();

        double GetLastRefreshed();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();

        /// <summary>
        /// The record-specific block starts here. A new field needs its setter and getter appended
        /// after the last getter so that existing slots keep their positions.
        /// </summary>
        void SetCheckItemName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetActionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetCompletionText([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetInstructions([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCheckItemName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetActionGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCompletionText();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInstructions();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }
}
