/*
 * Exposes one named parameter through COM: its name, its string value, an inherited flag, and an
 * attribute set reached through GetAttributes.
 */
namespace RT_PCB
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("3DB7920A-0B0D-47E2-B982-6C3EDFB6476A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_Parameter
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ParameterAttributes GetAttributes();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsInherited();
        string GetName();

        string GetValue();
        void SetIsInherited([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetName([In] string argValue);
        void SetValue([In] string argValue);
    }
}
