/*
 * Root of view settings: an indexed list of colour options, the section-view and 3D-view
 * sub-configurations, and the options-form data manager. Assign takes another configuration as its
 * source, and ResetToDefaults restores the defaults.
 */
using RT_ClientServerInterface;
using System;
using System.Runtime.InteropServices;

namespace RT_MBA.ViewConfiguration;

[Guid("1B9994CD-972E-44B8-B1AF-AD67214D505C")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_ViewConfiguration
{
    /// <summary>
    /// Colour options are then read one at a time by index through GetState_ColorOption.
    /// </summary>
    int GetState_ColorOptionCount();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_ColorOption GetState_ColorOption(int argIndex);

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_SectionViewConfiguration GetState_SectionViewConfiguration();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_View3DOptions GetState_View3DOptions();

    [return: MarshalAs(UnmanagedType.Interface)]
    IOptionsFormDataManager GetState_OptionsFormDataManager();

    void Assign([In][MarshalAs(UnmanagedType.Interface)] IMBA_ViewConfiguration argSourceConfiguration);

    void ResetToDefaults();

}
