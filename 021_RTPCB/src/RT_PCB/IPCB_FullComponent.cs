/*
 * Declares a read-only COM view of one component within a design variant. It gives identity
 * strings, library and vault identifiers, the footprint as a board component and its parameter
 * list. Every member is a getter, so nothing can be changed through it.
 */
using System;
using System.Runtime.InteropServices;
using RT_Workspace;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EA837236-916E-42DF-B39B-71D8A715ADA9")]
    public interface IPCB_FullComponent
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DesignVariant GetDesignVariant();

        TComponentKind GetKind();

        string GetComponentID();

        string GetDesignator();

        string GetComment();

        string GetDescription();

        string GetLibraryName();

        string GetLibraryItemID();

        string GetVaultGUID();

        string GetItemGUID();

        string GetRevisionGUID();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Component GetFootprint();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ParameterList GetParameters();
    }
}
