/*
 * Root of application-wide settings: it returns the PCB import options and the options-form data
 * manager, and offers a reset to defaults.
 */
using RT_ClientServerInterface;
using System;
using System.Runtime.InteropServices;

namespace RT_MBA.GeneralConfiguration;

[Guid("86B75FB2-2C2D-47CE-983F-0EE949AD87EA")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_GeneralConfiguration
{
    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_PCBImportOptions GetState_PCBImportOptions();

    [return: MarshalAs(UnmanagedType.Interface)]
    IOptionsFormDataManager GetState_OptionsFormDataManager();

    void ResetToDefaults();
}
