/*
 * Declares a COM object that holds an integer size and an indexed list of URL strings. It
 * redeclares Replicate and CopyTo from IEDM_Object with new so that, as an IUnknown-based
 * interface, it carries them in its own vtable ahead of its own members.
 */
namespace Rt_EDMS
{
    [System.Runtime.InteropServices.GuidAttribute("EF96A5FB-A462-40E0-95B6-10865C0E163A")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IULB_URLObject : IEDM_Object
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new IEDM_Object Replicate();
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDM_Object argObject);
        void SetSize(int argValue);
        int GetSize();
        /// <summary>
        /// GetURLsCount bounds the argIndex passed to GetURLs and DeleteURLs. AddURLs and
        /// DeleteURLs change that count, so it needs to be read again after either call.
        /// </summary>
        int GetURLsCount();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetURLs(int argIndex);
        void ClearURLs();
        /// <summary>
        /// Each URL is passed in as a BSTR and added as a single entry.
        /// </summary>
        void AddURLs([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argURL);
        void DeleteURLs(int argIndex);
    }
}
