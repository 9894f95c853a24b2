/*
 * Declares the COM contract for the result of a login. Besides the shared success flag and
 * message, it carries a session handle, user name and name parts, time zone and locale keys, a
 * rights string, contact GUID, email, last-login date, password-expired flag and profile picture.
 * It also holds a list of IPRT_Parameter entries and a fault code. Each value has a setter and a
 * matching getter. Unlike the GetULB result interfaces, it has no execution-date pair.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CE095CD9-D911-444A-AD59-4EB7D6DFE574")]
    public interface IResult_Login : IPRT_Result, IPortalObject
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
        /// <summary>
        /// All setters come before their getters in the vtable. Both groups must keep this exact
        /// order, because an IUnknown interface binds clients by slot position rather than by name.
        /// </summary>
        void SetSessionHandle([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetUsername([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetFirstName([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetLastName([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetFullName([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetTimeZoneSidKey([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetLanguageLocaleKey([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetLocaleSidKey([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetUserRightsString([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetContactGUID([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetEmail([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetLastLoginDate(double argValue);
        /// <summary>
        /// UnmanagedType.I1 sends the password-expired flag as one byte, so the native side must
        /// not treat it as a four-byte BOOL or a VARIANT_BOOL.
        /// </summary>
        void SetPasswordExpired([MarshalAs(UnmanagedType.I1)] [In] bool argValue);
        /// <summary>
        /// The profile picture crosses as a COM interface pointer typed IPortalProfilePicture, and
        /// GetProfilePicture returns it the same way.
        /// </summary>
        void SetProfilePicture([MarshalAs(UnmanagedType.Interface)] [In] IPortalProfilePicture argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSessionHandle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUsername();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFirstName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLastName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFullName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTimeZoneSidKey();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLanguageLocaleKey();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocaleSidKey();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserRightsString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContactGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEmail();
        double GetLastLoginDate();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetPasswordExpired();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalProfilePicture GetProfilePicture();
        /// <summary>
        /// The parameters form a list that works like the records in the other result interfaces.
        /// GetParameters returns the typed IPRT_Parameter, while AddParameters accepts any
        /// IPortalObject.
        /// </summary>
        int GetParameterCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_Parameter GetParameters(int argIndex);
        void ClearParameters();
        void AddParameters([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argP);
        void DeleteParameters(int argIndex);
        /// <summary>
        /// The fault-code pair takes the last slots, after the parameter methods. New members added
        /// at the end leave every earlier slot where existing clients expect it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFaultCode();
        void SetFaultCode([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
    }

}    // Rt_PortalObjectsInterfaces
