using System.Collections.Generic;
using System.Runtime.InteropServices;

// Host types of the embedded browser (the "WebAppHost" server) that the parts refer to; members are those the code calls.
namespace RT_WebAppHost
{
    public enum TBrowserOptions
    {
        bopAllowImpersonateSharing,
    }

    public sealed class TBrowserOptionsSet : HashSet<TBrowserOptions>
    {
        public TBrowserOptionsSet(params TBrowserOptions[] values) : base(values)
        {
        }
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWebAppHostModule
    {
        /// <summary>A browser form (IHTMLViewExternalForm) with no document of its own.</summary>
        object CreateSimpleBrowserForm(object argParent, TBrowserOptionsSet argOptions);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("145B6D2C-2A8C-4EED-9F1E-3EC088849709")]
    public interface IHTMLViewExternalForm
    {
        void NavigateTo([MarshalAs(UnmanagedType.BStr)] string argUrl);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLViewWithEvents
    {
        void SetOnLocationChange(IHTMLViewLocationChangeEvent argHandler);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLViewLocationChangeEvent
    {
        [DispId(4565)]
        void Invoke([MarshalAs(UnmanagedType.BStr)] string argNewLocation);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3D924906-F255-4EF4-833F-875960F21787")]
    public interface ICookieSetter
    {
        void SetCookie([MarshalAs(UnmanagedType.BStr)] string argUrl, [MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue,
            [MarshalAs(UnmanagedType.I1)] bool argSecure, [MarshalAs(UnmanagedType.I1)] bool argHttpOnly, [MarshalAs(UnmanagedType.I1)] bool argHasExpiration, long argExpiration);
    }
}
