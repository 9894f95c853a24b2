using System;
using System.Runtime.InteropServices;

// Host types of RT_UIThemes that the parts refer to; members are those the code calls.
namespace RT_UIThemes
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUITheme
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAttributeDictionary();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHRID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLayoutId();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIThemeManager
    {
        RT_UIThemes.IUITheme CurrentUITheme();
    }
}
