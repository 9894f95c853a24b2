/*
 * Options of one section plane: a name, an enabled flag, a flipped flag and whether the plane can
 * be disabled. The name crosses as a BSTR and each flag as one byte.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_MBA.ViewConfiguration;

[Guid("4C8FA258-73B9-49BC-B719-8350A35A3697")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_SectionViewPlaneOptions
{
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Name();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_CanDisable();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Flipped();

    /// <summary>
    /// CanDisable has no setter, so clients can only read it.
    /// </summary>
    void SetState_Name([In][MarshalAs(UnmanagedType.BStr)] string argValue);

    void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

    void SetState_Flipped([MarshalAs(UnmanagedType.I1)] bool argValue);

} // IMBA_SectionViewPlaneOptions
