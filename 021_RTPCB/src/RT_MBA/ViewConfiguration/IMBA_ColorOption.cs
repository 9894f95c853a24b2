/*
 * COM view of one named colour option. It exposes an enabled flag, whether the option may be
 * disabled, whether a single colour is used, two colours as 32-bit unsigned values and two integer
 * colour IDs.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_MBA.ViewConfiguration;

[Guid("5D068417-AA06-4436-AF03-631425C11549")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_ColorOption
{
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_AllowDisable();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_SingleColor();

    uint GetState_Color1();

    uint GetState_Color2();

    int GetState_ColorID1();

    int GetState_ColorID2();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Name();

    /// <summary>
    /// Only the enabled flag and the two colours have setters; the name, the IDs and the other two
    /// flags are read-only here.
    /// </summary>
    void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

    void SetState_Color1([In] uint argValue);

    void SetState_Color2([In] uint argValue);

} // IMBA_ColorOption
