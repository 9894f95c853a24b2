/*
 * Exposes to COM, through IUnknown and a fixed GUID, methods that set, read and delete a
 * cross-reference state string passed as a BSTR.
 */
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// IUnknown clients bind by vtable slot, so reordering methods or changing the GUID breaks
    /// compiled callers.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("89427843-7F45-47E3-8939-D7CFDFCB40B2")]
    public interface ISchCrossReferenceObject
    {
        void SetState_CrossRef([MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CrossRef();
        void DeleteCrossRef();
    }
}
