/*
 * COM interface with a single method that hands an IUITheme interface pointer, in only, to the
 * implementer.
 */
using System;

using System.Runtime.InteropServices;

using RT_UIThemes;
using Basic;

namespace RT_UIThemes
{
    [ComVisible(true)]
    [Guid("8923148C-4C2E-4A97-9800-3D99B8092BF5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIThemeSupport
    {
        void ApplyUITheme([MarshalAs(UnmanagedType.Interface)] [In] IUITheme argTheme);
    }
}
